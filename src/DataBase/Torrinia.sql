-- Tabelas do Torrinia (MySQL/MariaDB). Carregar no banco que a string de conexão nomeia.
-- As flags são INT (0/1): os relatórios as comparam como o texto "0"/"1".

CREATE TABLE IF NOT EXISTS Empresa (
    CodEmpr INT AUTO_INCREMENT PRIMARY KEY,
    CNPJEmpr VARCHAR(20),
    RazaoEmpr VARCHAR(150),
    NReduzEmpr VARCHAR(100),
    Tel1Empr VARCHAR(20),
    LogrEndEmpr VARCHAR(150),
    NumEndEmpr VARCHAR(20),
    ComplEndEmpr VARCHAR(100),
    BairroEndEmpr VARCHAR(100),
    CidadeEndEmpr VARCHAR(100),
    CodUFEmpr VARCHAR(2),
    CEPEmpr VARCHAR(10),
    EmailEmpr VARCHAR(150),
    FlagAtivoEmpr INT NOT NULL DEFAULT 0,
    FlagMatriz INT NOT NULL DEFAULT 0,
    CodEmprMatriz INT NOT NULL DEFAULT 0,
    QtdUsers INT NOT NULL DEFAULT 0,
    DtHrCadEmpr DATETIME NOT NULL,
    PrecoPadraoKm DECIMAL(10,2) NOT NULL DEFAULT 0,
    ServidorSmtp VARCHAR(150),
    Porta INT NOT NULL DEFAULT 0,
    HabilitaSsl INT NOT NULL DEFAULT 0,
    UsuarioAutenticacao VARCHAR(150),
    SenhaAutenticacao VARCHAR(150)
);

CREATE TABLE IF NOT EXISTS Perfil (
    CodPerfil INT AUTO_INCREMENT PRIMARY KEY,
    NomPerfil VARCHAR(100),
    FlagAtivoPerfil INT NOT NULL DEFAULT 0,
    DtHrCadPerfil DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS Usuario (
    CodUsu INT AUTO_INCREMENT PRIMARY KEY,
    CodPerfil INT NOT NULL DEFAULT 0,
    LoginUsu VARCHAR(100),
    SenhaUsu VARCHAR(100),
    DtInclusaoUsu DATETIME NOT NULL,
    FlagAtivoUsu INT NOT NULL DEFAULT 0,
    CodEmpr INT NOT NULL DEFAULT 0,
    LogradouroPadraoIni VARCHAR(200),
    LatitudeLogIni DECIMAL(10,7) NOT NULL DEFAULT 0,
    LongitudeLogIni DECIMAL(10,7) NOT NULL DEFAULT 0,
    LogradouroPadraoFim VARCHAR(200),
    LatitudeLogFim DECIMAL(10,7) NOT NULL DEFAULT 0,
    LongitudeLogFim DECIMAL(10,7) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Cargo (
    CodCargo INT AUTO_INCREMENT PRIMARY KEY,
    NomeCargo VARCHAR(100),
    DtHrCadCargo DATETIME NOT NULL,
    CargoAtivo INT NOT NULL DEFAULT 0,
    PossuiSupervisor INT NOT NULL DEFAULT 0,
    CodEmpr INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Funcionario (
    CodFunc INT AUTO_INCREMENT PRIMARY KEY,
    NomeFunc VARCHAR(150),
    Tel1Func VARCHAR(20),
    CpfFunc VARCHAR(14),
    CodCargo INT NOT NULL DEFAULT 0,
    CodGestorFunc INT NOT NULL DEFAULT 0,
    FlagAtivoFunc INT NOT NULL DEFAULT 0,
    CodUsu INT NOT NULL DEFAULT 0,
    DtHrCadFunc DATETIME NOT NULL,
    CodEmpr INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Cliente (
    CodCli INT AUTO_INCREMENT PRIMARY KEY,
    CGCCPFCli VARCHAR(20),
    RazaoCli VARCHAR(150),
    NReduzCli VARCHAR(100),
    IECli VARCHAR(20),
    Tel1Cli VARCHAR(20),
    LogrEnd VARCHAR(150),
    ComplEnd VARCHAR(100),
    NumEnd VARCHAR(20),
    BairroEnd VARCHAR(100),
    CidadeEnd VARCHAR(100),
    CodUF VARCHAR(2),
    CEP VARCHAR(10),
    Email VARCHAR(150),
    FlagAtivoCli INT NOT NULL DEFAULT 0,
    DtHrCadCli DATETIME NOT NULL,
    CodEmpr INT NOT NULL DEFAULT 0,
    LatitudeEnd DECIMAL(10,7) NOT NULL DEFAULT 0,
    LongitudeEnd DECIMAL(10,7) NOT NULL DEFAULT 0,
    CodFunc INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS TipoCliente (
    CodTipoCliente INT AUTO_INCREMENT PRIMARY KEY,
    NomeTipoCliente VARCHAR(100),
    FlagAtivoTipoCliente INT NOT NULL DEFAULT 0,
    DtHrCadTipoCliente DATETIME NOT NULL,
    CodEmpr INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS TipoDespesa (
    CodTipoDespesa INT AUTO_INCREMENT PRIMARY KEY,
    NomeDespesa VARCHAR(100),
    FlagAtivoTipoDespesa INT NOT NULL DEFAULT 0,
    DtHrCadTipoDespesa DATETIME NOT NULL,
    CodEmpr INT NOT NULL DEFAULT 0
);

-- Sem check-in ou check-out a data fica 0001-01-01 00:00:00 (DateTime.MinValue). Distancia vem do app de campo.
CREATE TABLE IF NOT EXISTS Tarefa (
    CodTarefa INT AUTO_INCREMENT PRIMARY KEY,
    DescricaoTarefa VARCHAR(500),
    CodCli INT NOT NULL DEFAULT 0,
    FlagFinalizadaTarefa INT NOT NULL DEFAULT 0,
    DtHrCadTarefa DATETIME NOT NULL,
    DtHrCheckIn DATETIME NOT NULL,
    DtHrCheckOut DATETIME NOT NULL,
    DescricaoServico VARCHAR(500),
    CodFunc INT NOT NULL DEFAULT 0,
    Observacoes VARCHAR(1000),
    CodEmpr INT NOT NULL DEFAULT 0,
    Distancia DOUBLE
);

CREATE TABLE IF NOT EXISTS AnexoTarefa (
    CodAnexo INT AUTO_INCREMENT PRIMARY KEY,
    CodTarefa INT NOT NULL DEFAULT 0,
    CodReembolso INT NOT NULL DEFAULT 0,
    DocBin LONGBLOB
);

-- Os pontos do trajeto são gravados pelo app de campo.
CREATE TABLE IF NOT EXISTS HistoricoTrajeto (
    CodHistorico INT AUTO_INCREMENT PRIMARY KEY,
    CodEmpr INT NOT NULL,
    CodUsu INT NOT NULL,
    DtHrHistorico DATETIME NOT NULL,
    Latitude DECIMAL(10,7) NOT NULL,
    Longitude DECIMAL(10,7) NOT NULL
);

CREATE TABLE IF NOT EXISTS Reembolso (
    CodReembolso INT AUTO_INCREMENT PRIMARY KEY,
    CodTarefa INT NOT NULL DEFAULT 0,
    CodCliente INT NOT NULL DEFAULT 0,
    Kilometragem DECIMAL(10,2) NOT NULL DEFAULT 0,
    Situacao INT NOT NULL DEFAULT 0,
    DtHrCadReembolso DATETIME NOT NULL,
    CodEmpr INT NOT NULL DEFAULT 0,
    CodFunc INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ReembolsoDespesa (
    CodReembolsoDespesa INT AUTO_INCREMENT PRIMARY KEY,
    CodReembolso INT NOT NULL DEFAULT 0,
    CodDespesa INT NOT NULL DEFAULT 0,
    DtHrCadReembolsoDespesa DATETIME NOT NULL,
    ValorDespesa DECIMAL(10,2) NOT NULL DEFAULT 0,
    CodEmpr INT NOT NULL DEFAULT 0,
    CodFunc INT NOT NULL DEFAULT 0,
    Observacao VARCHAR(1000),
    FlagAutorizado INT NOT NULL DEFAULT 0,
    QtdKm DECIMAL(10,2) NOT NULL DEFAULT 0,
    Pago INT NOT NULL DEFAULT 0,
    LogAcoes TEXT
);

CREATE TABLE IF NOT EXISTS DocumentoReembolso (
    AnexoReembolso INT AUTO_INCREMENT PRIMARY KEY,
    CodReembolso INT NOT NULL DEFAULT 0,
    NomeAnexo VARCHAR(200),
    UrlAnexo VARCHAR(500),
    AnexoBin LONGBLOB
);
